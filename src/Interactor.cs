/*
 * When Dialogue.inDialogue is false, a left click casts a ray from InteractorSource forward up to
 * InteractRange. If the first collider hit has an IInteractable component on its own object,
 * Interact is called on it.
 */
using UnityEngine;

public class Interactor : MonoBehaviour
{
    public Transform InteractorSource;
    public float InteractRange;

    void Update()
    {
        if(!Dialogue.inDialogue)
        {
            if (Input.GetMouseButtonDown(0))
            {
                Ray r = new Ray(InteractorSource.position, InteractorSource.forward);
                if (Physics.Raycast(r, out RaycastHit hitInfo, InteractRange))
                {
                    // TryGetComponent looks only at the collider's own GameObject, not its parents
                    // or children.
                    if (hitInfo.collider.gameObject.TryGetComponent(out IInteractable interactObj))
                    {
                        interactObj.Interact();
                    }
                }
            }
        }
    }
}
