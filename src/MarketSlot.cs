/*
 * Shows one market Item's icon and remaining stock, and handles buying and selling it. A purchase
 * needs stock, enough money and room in the inventory, and only then lowers stock and charges the
 * cost. A sale removes one unit from the inventory and then raises stock and credits the cost.
 * Both refresh the market and inventory slots.
 */
using UnityEngine;
using UnityEngine.UI;

public class MarketSlot : MonoBehaviour
{
    
    [SerializeField]
    private Image image;

    [SerializeField]
    private Text InStock;

    private Item _item;

    public Item item
    {
        get
        {
            return _item;
        }

        set
        {
            _item = value;


            if (_item == null)
            {
                image.enabled = false;

                InStock.text = string.Empty;
            }
            else
            {
                image.sprite = _item.Icon;
                image.enabled = true;
                // This shows Stocked, the market's remaining count, not the player's Amount.
                InStock.text = _item.Stocked.ToString();
            }
        }
    }

    void OnValidate()
    {
        if (image == null)
        {
            var images = GetComponentsInChildren<Image>();
            foreach (Image img in images)
            {
                if (img.name == "Item")
                {
                    image = img;
                }
            }

        }

        // The Text child named "InStock" is linked only if no reference was set in the Inspector.
        if (InStock == null)
        {
            var texts = GetComponentsInChildren<Text>();
            foreach (Text txt in texts)
            {
                if (txt.name == "InStock")
                {
                    InStock = txt;
                }
            }

        }
    }

    /// <summary>
    /// For example, with cost 50, Money 1000 and Stocked 10, a purchase leaves Money at 950 and
    /// Stocked at 9.
    /// </summary>
    public void BuyItem()
    {
        for (int i = 0; i < Inventory.Instance.items.Count; i++)
        {
            // This path applies when the player already holds a same-named item, so AddItem stacks
            // onto it.
            if (Inventory.Instance.items[i].Name == _item.Name && _item.Stocked > 0)
            {
                // The && checks short-circuit, so AddItem runs only after the money check passes;
                // no item is added without funds.
                if (MarketController.Instance.Money >= _item.cost && Inventory.Instance.AddItem(_item))
                {
                    _item.Stocked--;
                    MarketController.Instance.Money -= _item.cost;
                    MarketController.Instance.RefreshUI();
                    Inventory.Instance.RefreshUI();
                }
                    // It returns even when the purchase failed, so the fallback below does not
                    // retry it.
                    return;

            }
        }

      
        // With no matching item in the inventory, the same checks guard adding a new entry.
        if (_item.Stocked > 0 && MarketController.Instance.Money >= _item.cost && Inventory.Instance.AddItem(_item))
        {
            _item.Stocked--;
            MarketController.Instance.Money -= _item.cost;
            MarketController.Instance.RefreshUI();
            Inventory.Instance.RefreshUI();
        }

    }

    public void SellItem()
    {
        for (int i = 0; i < Inventory.Instance.items.Count; i++)
        {
            if (Inventory.Instance.items[i].Name == _item.Name)
            {
                // A sale pays back the full cost, e.g. Corn at 100 adds 100 to Money and 1 to
                // Stocked.
                if (Inventory.Instance.RemoveItem(_item))
                {
                    _item.Stocked++;
                    MarketController.Instance.Money += _item.cost;
                    MarketController.Instance.RefreshUI();
                    Inventory.Instance.RefreshUI();
                }
               return;
            }
        }

        // When no item of the same name is held, RemoveItem finds nothing and returns false, so
        // nothing changes.
        if(Inventory.Instance.RemoveItem(_item))
        {
            _item.Stocked++;
            MarketController.Instance.Money += _item.cost;
            MarketController.Instance.RefreshUI();
            Inventory.Instance.RefreshUI();
        }
    }
}
