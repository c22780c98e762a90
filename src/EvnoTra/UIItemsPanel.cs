/*
 * The Items panel: each item's name and how many the player holds.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EvnoTra
{
    public class UIItemsPanel : MonoBehaviour, IUIPanel
    {
        /// <summary>
        /// One text per item, matched to ItemsManager.ItemsData by index; there must be at least as
        /// many texts as items.
        /// </summary>
        public Text[] ItemTexts;
        public PanelType UIPanelType;

        public PanelType GetPanelType()
        {
            return UIPanelType;
        }

        public void InitializePanel()
        {
            UpdatePanel();
        }

        public void OpenPanel()
        {
            gameObject.SetActive(true);
            // Refreshed on every open, since amounts can change while the panel is closed.
            UpdatePanel();
        }

        public void UpdatePanel()
        {
            ItemData[] items = Singleton<ItemsManager>.Instance.ItemsData;
            for (int i = 0; i < items.Length; i++)
            {
                // Name and count, e.g. an item named Key with Amount 3 reads "Key x3".
                ItemTexts[i].text = items[i].Name + " x" + items[i].Amount;
            }
        }

        public void ClosePanel()
        {
            gameObject.SetActive(false);
        }
    }
}
