/*
 * Holds the item assets.
 */
namespace EvnoTra
{
    public class ItemsManager : Singleton<ItemsManager>
    {
        public ItemData[] ItemsData;
    }
}
