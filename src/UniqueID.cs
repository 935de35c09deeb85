using UnityEngine;

// Attach this component to any GameObject that does not have its own ID.
// This component was required due to the fact that Unity's prefabs and
// serialized scene objects do not encapsulate a unique idenfifier. As
// a result, the component's inherited InstanceID is inconsistent
// across instances (in the editor or at runtime).
// 
// The goal with this script is to provide an efficient mechanism for
// generating a unqiue identifier that is consistent for a given object
// irrespective of where it lives (beyond changes in local space position).

public class UniqueID : MonoBehaviour
{
    public string ID { get; private set; }

    void Awake()
    {
        // Built from squared distance to the origin, name and sibling index. An object named Chest
        // at (3,4,0) as third child gives "25-Chest-2". Objects matching in all three share an ID.
        ID = transform.position.sqrMagnitude + "-" + name + "-" + transform.GetSiblingIndex();
    }
}
