/*
 * Turns one unit of the selected crop into one of its seeds. The seed is taken from SeedList at
 * the Seed enum's index, so that order must match ItemController's Corn, Wheat, Apple order. If
 * the seed cannot be added, the crop is put back. Any other selection, or no selection, does
 * nothing.
 */
using UnityEngine;

public class SeedMaker : MonoBehaviour
{   
    enum Seed
    {
        Corn, //0
        Wheat, //1
        Apple //2
    }

    Inventory inventory;
    Seed seed;
 

    private void Start()
    {
        // Inventory.Instance is assigned in Inventory's Awake, which runs before this Start.
        inventory = Inventory.Instance;
    }

    public void MakeSeed()
    {
        Item selecteditem = inventory.SelectedItem;

        if (selecteditem != null)
        {
            switch (selecteditem.Name)
            {
                case "Wheat":

                    // (int)Seed.Wheat is 1, so SeedList[1] gives the "Wheat Seed" item.
                    seed = Seed.Wheat;
                    // Removing first can free a slot, so adding the seed may succeed even when the
                    // inventory was full.
                    inventory.RemoveItem(selecteditem);
                    if (!inventory.AddItem(ItemController.Instance.SeedList[((int)seed)]))
                        inventory.AddItem(selecteditem);
                    break;
                case "Corn":

                    seed = Seed.Corn;
                    inventory.RemoveItem(selecteditem);
                    if (!inventory.AddItem(ItemController.Instance.SeedList[((int)seed)]))
                        inventory.AddItem(selecteditem);
                    break;

                case "Apple":
                
                    seed = Seed.Apple;
                    inventory.RemoveItem(selecteditem);
                    if (!inventory.AddItem(ItemController.Instance.SeedList[((int)seed)]))
                        inventory.AddItem(selecteditem);
                    break;
            }
        }
    }
}
