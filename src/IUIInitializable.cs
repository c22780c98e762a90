/// <summary>
/// Contract for UI pieces drawn once at setup and redrawn on demand.
/// </summary>
public interface IUIInitializable
{
    //Initialize function.
    void InitializeUI();
    //Updates UI.
    void UpdateUI();
}
