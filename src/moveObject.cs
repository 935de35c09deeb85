/*
 * Interacting moves and/or rotates a named scene object between its starting pose and an
 * editor-set end pose, animating frame by frame with async tasks. MoveableObjectSet keeps the IDs
 * of objects left in their moved state, and Start reads it to snap them straight there. Toggleable
 * objects can be used again, with start and end swapped so the object goes back, and hasMoved
 * flips to match.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

public class moveObject : Interactable
{
    public static System.Action isMoving;
    public static System.Action finishedMoving;
    public string objectToMove;
    private GameObject go;

    public bool willMove;
    public bool willRotate;

    public bool isToggeable;

    private Vector3 objectStartPosition;
    public Vector3 objectEndPosition;

    private Quaternion objectStartRotation;
    public Quaternion objectEndRotation;

    private Vector3 temp1;
    private Quaternion temp2;

    public float objectSpeed;

    public bool hasMoved;
    private float step;




    void Start()
    {
        // objectToMove must name an active scene object, since the start pose is read from it
        // here.
        go = GameObject.Find(objectToMove);
        objectStartPosition = go.transform.position;
        objectStartRotation = go.transform.rotation;

        uniqueID = GetComponent<UniqueID>();
        moveableObjectSet = FindObjectOfType<MoveableObjectSet>();

        if(moveableObjectSet.moveableObjects.Contains(uniqueID.ID))
        {
            hasMoved = true;
        }

        // A saved, non-toggleable object snaps to its end pose and can no longer be used; a
        // toggleable one snaps too but stays usable.
        if (hasMoved == true && isToggeable == false)
        {
            isInteractable = false;
            MoveControllerFast();
        }
        else
        {
            isInteractable = true;
        }

        if(hasMoved == true && isToggeable == true)
        {
            MoveControllerFast();
        }

        // With one kind of motion off, its end equals its start, so Swap leaves that part
        // unchanged.
        if (willMove == false)
        {
            objectEndPosition = objectStartPosition;
        }

        if (willRotate == false)
        {
            objectEndRotation = objectStartRotation;
        }
    }

    private MoveableObjectSet moveableObjectSet;
    private UniqueID uniqueID;

    public async override void Interact(){
        // The ID is recorded before the motion starts and removed afterwards only when the use put
        // the object back.
        moveableObjectSet.moveableObjects.Add(uniqueID.ID);

        isInteractable = false;
        // Interaction stays off until every started motion finishes, so a second use cannot begin
        // mid-move.
        await Task.WhenAll(MoveController());
        if(isToggeable == true)
        {
            isInteractable = true;
        }
        SaveGame.canSave = true;

        // hasMoved flips each use: false to true on the first, back to false on the next toggle.
        hasMoved = !hasMoved;

        if(hasMoved == false)
        {
            moveableObjectSet.moveableObjects.Remove(uniqueID.ID);
        }
    }

    /// <summary>
    /// Exchanges start and end for both position and rotation at once.
    /// </summary>
    private void Swap()
    {
        temp1 = objectStartPosition;
        objectStartPosition = objectEndPosition;
        objectEndPosition = temp1;

        temp2 = objectStartRotation;
        objectStartRotation = objectEndRotation;
        objectEndRotation = temp2;

    }

    private void MoveControllerFast()
    {
        if(willMove == true)
        {
        go.transform.position = objectEndPosition;
        }

        if(willRotate == true)
        {
        go.transform.rotation = objectEndRotation;
        }
    }

    /// <summary>
    /// Starts the enabled motions together and completes when all are done; with neither enabled
    /// the list is empty and it completes at once.
    /// </summary>
    private async Task MoveController()
    {
        var Tasks = new List<Task>();
            
        if(willMove == true)
        {
            Tasks.Add(Move());
        }

        if(willRotate == true)
        {
            Tasks.Add(Rotate());
        }
        
        await Task.WhenAll(Tasks);

    }

    private async Task Move()
    {
        // Being at the end already means the last use ended here, so start and end are swapped to
        // head back.
        if (go.transform.position == objectEndPosition)
        {
            Swap();
        }

        while (go.transform.position != objectEndPosition)
        {
            // Per-frame distance, taken from deltaTime on each frame of a move; Rotate scales it by
            // 20 for degrees.
            step = objectSpeed * Time.deltaTime;
            // MoveTowards never overshoots, so the loop ends exactly at objectEndPosition.
            go.transform.position = Vector3.MoveTowards(go.transform.position, objectEndPosition, step);
            // Yields so each step runs on a later call, letting Unity draw frames between steps.
            await Task.Yield();
        }
    }

    private async Task Rotate()
    {
        if (go.transform.rotation == objectEndRotation)
        {
            Swap();
        }

        while (go.transform.rotation != objectEndRotation)
        {
            step = objectSpeed * Time.deltaTime;
            // With objectSpeed 2 and deltaTime 0.02, step is 0.04, so the rotation turns at most
            // 0.8 degrees this frame.
            go.transform.rotation = Quaternion.RotateTowards(go.transform.rotation, objectEndRotation, (step * 20));
            await Task.Yield();
        }
    }
}
