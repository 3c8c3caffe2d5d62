/// <summary>
/// An object that Interactor can click on.
/// </summary>
public interface IInteractable
{
    void Interact();
}
