using System.Collections;
using System.Collections.Generic;
using UnityEngine;


[RequireComponent(typeof(SpriteRenderer))]

public class ItemChestSprite : Interactable
{

    private ItemChestSet itemChestSet;
    private UniqueID uniqueID;
    private bool isOpen; 

    public Sprite open;
    public Sprite closed;
    private SpriteRenderer sr;

    public GameObject flair;
    public GameObject itemAttack;
    public GameObject itemHealth;
    public GameObject itemCoins;

    private float step;

    private GameObject[] go = new GameObject[3];
    private int[] rewardsArray = new int[3];

    //change height of specific in editor
    private Vector3[] flairOffset = new Vector3[]{new Vector3(-1.5f, 1f, 0),
    new Vector3(0f, 2f, 0), new Vector3(1.5f, 1f, 0)};

    /// <summary>
    /// Rewards are rolled when the chest is created, not when it is opened. Random.Range with ints
    /// excludes the maximum, so each roll is 0, 1 or 2.
    /// </summary>
    void Awake()
    {
        for(int i = 0; i < 3; i++)              //Random no. gen
        {
            rewardsArray[i] = Random.Range(0, 3);
        }
    }

    public override void Interact(){
        sr.sprite = open;
        isOpen = true;
        isInteractable = false;
        itemChestSet.itemChests.Add(GetComponent<UniqueID>().ID); //save spriteConstant

        // Set once from the current frame's deltaTime, then used as a fixed distance per frame by
        // Move.
        step = 1.0f * Time.deltaTime;    //movement speed of the particles

        ScoreManager.addPoints(100);

        //create particles and increase them in the y axis
        for(int i = 0; i < 3; i++)
        {
            go[i] = Instantiate(flair, transform.position, Quaternion.identity);
            // Each particle goes to its own offset: up-left, straight up and up-right.
            StartCoroutine(Move(go[i], transform.position + flairOffset[i]));
        }

        StartCoroutine(destroyFlair());
        StartCoroutine(createRewards());
    }


    void Start()
    {
        uniqueID = GetComponent<UniqueID>();             
        itemChestSet = FindObjectOfType<ItemChestSet>();

        if(itemChestSet.itemChests.Contains(uniqueID.ID)) //load save data
        {
            isOpen = true;
        }

        sr = GetComponent<SpriteRenderer>();

        if(isOpen == false)
        {
            sr.sprite = closed;
            isInteractable = true;
        }
        else
        {
            sr.sprite = open;
        }
    }

    //moves particles towards final position
    IEnumerator Move(GameObject go1, Vector3 endPos)
    {
        // The null check stops the loop once destroyFlair has removed the object.
        while(go1 != null && go1.transform.position != endPos)
        {
            go1.transform.position = Vector3.MoveTowards(go1.transform.position, endPos, step);
            yield return null;      //wait until end of frame to continue
        }
    }

    //destroy particles after a while
    IEnumerator destroyFlair()
    {
        // The particles are destroyed at 3.1 s, just before the rewards appear at 3.25 s, and in
        // the same spots.
        yield return new WaitForSeconds(3.100f);    //if the particles are not destroying,
                                                    //it is likely because this specific number
                                                    //is higher than the animation length

        for(int i = 0; i < 3; i++)
        {
            Destroy(go[i]);
        }
    }

    //generate rewards based on random number
    IEnumerator createRewards()
    {
        yield return new WaitForSeconds(3.25f);

        for(int i = 0; i < 3; i++)
        {
            switch(rewardsArray[i]){
                case 0:
                    // Reward codes: 0 gives attack, 1 health, 2 coins.
                    go[i] = Instantiate(itemAttack, transform.position + flairOffset[i],
                    Quaternion.identity);
                    break;
                case 1:
                    go[i] = Instantiate(itemHealth, transform.position + flairOffset[i],
                    Quaternion.identity);
                    break;
                case 2:
                    go[i] = Instantiate(itemCoins, transform.position + flairOffset[i],
                    Quaternion.identity);
                    break;
            }
            
        }
    }
}
