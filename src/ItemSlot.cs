/*
 * Shows one inventory Item's icon, name and amount in a UI cell. Assigning the item property
 * updates the widgets at once, and null hides the icon and blanks both texts. OnValidate links
 * unset widget references to child objects found by name.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemSlot : MonoBehaviour
{

    [SerializeField]
    private Image image;

    [SerializeField]
    private Text itemName;

    [SerializeField]
    private Text itemAmount;

    private Item _item;

    /// <summary>
    /// Values are copied only at assignment, so an Amount change shows only after the item is
    /// reassigned, which Inventory.RefreshUI does.
    /// </summary>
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

                itemName.text = string.Empty;
                itemAmount.text = string.Empty;
            }
            else
            {
                image.sprite = _item.Icon;
                image.enabled = true;

                itemName.text = _item.Name;
                itemAmount.text = _item.Amount.ToString();
            }
        }
    }

    void OnValidate()
    {
        // GetComponentsInChildren also searches this object. If several images are named "Item",
        // the last one found wins.
        if(image == null)
        {
            var images = GetComponentsInChildren<Image>();
            foreach (Image img in images)
            {
                if(img.name == "Item")
                {
                    image = img;
                }
            }

        }

        // References already set are left alone, so Inspector choices override the lookup by name.
        if (itemName == null)
        {
            var texts = GetComponentsInChildren<Text>();
            foreach (Text txt  in texts)
            {
                if (txt.name == "ItemName")
                {
                    itemName = txt;
                }
            }

        }

        // This searches the same Text children again, matching the name "ItemAmount" instead.
        if (itemAmount == null)
        {
            var texts = GetComponentsInChildren<Text>();
            foreach (Text txt in texts)
            {
                if (txt.name == "ItemAmount")
                {
                    itemAmount = txt;
                }
            }

        }
    }
}
