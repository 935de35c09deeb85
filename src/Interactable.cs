using UnityEngine;

/// <summary>
/// Base class for things the player can use. A trigger collider shows an icon while the player is
/// inside it.
/// </summary>
[RequireComponent(typeof(BoxCollider2D))]
public abstract class Interactable : MonoBehaviour {
    // objects own unique pop up sprite (optional)
    public GameObject interactableIcon;

    // holds clone of above object
    protected GameObject _interactableIcon;

    // where above object is located
    public Vector3 iconOffset = new Vector3 (0, 1f, 0);

    // determines if object will be interactable or not
    public bool isInteractable;

    public abstract void Interact();

    /// <summary>
    /// Reset runs only in the editor when the component is added or reset, and sets the collider to
    /// trigger mode.
    /// </summary>
    private void Reset() {
        // instead using code to instead accomplish, you can use the "RequireComponent" attribute and pass in a type as an argrument
        // ie [RequireComponent (typeof (BoxCollider2d))]
        GetComponent<BoxCollider2D>().isTrigger = true;

    }

    void Update(){
        if(isInteractable){
            GetComponent<BoxCollider2D>().enabled = true;
        } else {
            // Turning interactability off also removes any icon that is showing.
            Destroy(_interactableIcon);
            GetComponent<BoxCollider2D>().enabled = false;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision) {
        if(collision.CompareTag("Player") && isInteractable && interactableIcon != null){
        // A new icon is made on every entry; leaving destroys only the last one stored. Without an
        // icon prefab there is nothing to show.
        _interactableIcon = Instantiate(
            interactableIcon,
            transform.position + iconOffset,
            transform.rotation
            );
        }
    }

    private void OnTriggerExit2D(Collider2D collision) {
        if(collision.CompareTag("Player")){
            Destroy(_interactableIcon);
        }
    }
}
