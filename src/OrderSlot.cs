/*
 * Shows one order's crop icon and required quantity. CompleteOrder takes that quantity from a
 * matching inventory stack and pays above the crop's cost. OnValidate links unset image and text
 * references to children found by name.
 */
using UnityEngine;
using UnityEngine.UI;

public class OrderSlot : MonoBehaviour
{

    [SerializeField]
    private Image image;

    [SerializeField]
    private Text OrderedText;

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
            }
            else
            {
                image.sprite = _item.Icon;
                image.enabled = true;
                // OrderedAmount is read at assignment, so a later change shows only after the item
                // is reassigned.
                OrderedText.text = OrderedAmount.ToString();
            }
        }
    }

    /// <summary>
    /// This is the number of units CompleteOrder removes and pays for.
    /// </summary>
    public int OrderedAmount = 1;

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

        if (OrderedText == null)
        {
            var texts = GetComponentsInChildren<Text>();
            foreach (Text txt in texts)
            {
                if (txt.name == "OrderedText")
                {
                    OrderedText = txt;
                }
            }

        }
    }


    public void CompleteOrder()
    {
        for (int i = 0; i < Inventory.Instance.items.Count; i++)
        {
            // Only a same-named stack holding at least OrderedAmount qualifies, e.g. an order for
            // 2 skips a stack of 1.
            if (Inventory.Instance.items[i].Name == _item.Name && Inventory.Instance.items[i].Amount >= OrderedAmount)
            {
                if (Inventory.Instance.RemoveItemAmount(_item, OrderedAmount))
                {
                    // Pay is cost times amount times a random factor from 1.1 to 1.5, rounded. For
                    // example, Wheat at 150, 2 units and a factor of 1.3 gives 390.
                    MarketController.Instance.Money += Mathf.RoundToInt(_item.cost * OrderedAmount * Random.Range(1.1f, 1.5f));
                    MarketController.Instance.RefreshUI();
                    Inventory.Instance.RefreshUI();
                }
                // Only the first qualifying stack is used; if none qualifies, nothing happens.
                return;
            }
        }
    }



}
