using UnityEngine;

public class ItemChest : Interactable 
{
    public override void Interact(){

    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
