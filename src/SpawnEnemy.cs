using UnityEngine;

public class SpawnEnemy : MonoBehaviour
{
    public GameObject enemy;
    // Start is called before the first frame update
    void Start()
    {
        // An unassigned prefab makes Instantiate throw; the catch logs the error instead.
        try
        {
            Instantiate(enemy, new Vector3(5,0,0), Quaternion.identity);
        }
        catch
        {
            Debug.Log("Enemy object not in inspector");
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
