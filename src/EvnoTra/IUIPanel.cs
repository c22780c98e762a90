/*
 * Contract UIPanelsManager relies on: panels are keyed by GetPanelType, initialised once at start,
 * then opened, updated while open and closed.
 */
namespace EvnoTra
{
    /// <summary>
    /// Every panel has to implement this interface 
    /// to get correctly called by panels manager
    /// </summary>
    public interface IUIPanel
    {
        PanelType GetPanelType();
        void InitializePanel();
        void OpenPanel();
        void UpdatePanel();
        void ClosePanel();
    }
}
