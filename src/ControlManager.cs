/*
 * Toggles the pause menu, the inventory canvas and the market canvas, each with its own private
 * flag. Pausing sets Time.timeScale to 0, which freezes time-scaled updates, and unpausing sets it
 * back to 1. The Escape key and OpenMenu share the paused flag, so a button and the key stay in
 * step. The other two canvases are shown or hidden by enabling their Canvas component, without
 * changing their GameObject.
 */
using UnityEngine;

public class ControlManager : MonoBehaviour
{

    public Canvas PauseMenu;
    private bool paused;

    public Canvas InventoryCanvas;
    private bool inventoryOpen;

    public Canvas MarketCanvas;
    private bool marketOpen;

    void Awake()
    {
        // timeScale is global and outlives a scene load, so it is reset here in case an earlier
        // scene was left paused.
        Time.timeScale = 1;
        PauseMenu.gameObject.SetActive(false);
    }
    // Update is called once per frame
    void Update()
    {
        if (PauseMenu != null) 
        {
            if (Input.GetKeyDown(KeyCode.Escape)) 
            {
                if (!paused) 
                {
                    Time.timeScale = 0;
                    PauseMenu.gameObject.SetActive (true);
                } 
                else 
                {
                    Time.timeScale = 1;
                    PauseMenu.gameObject.SetActive (false);
                }
                // The flag is flipped after acting, so the next press does the opposite, e.g.
                // open, then close.
                paused = !paused;
            }
        }
    }

    public void OpenMenu()
    {
        if (PauseMenu != null)
        {
                // Uses the same branches as the Escape key in Update.
                if (!paused)
                {
                    Time.timeScale = 0;
                PauseMenu.gameObject.SetActive(true);
                }
                else
                {
                    Time.timeScale = 1;
                PauseMenu.gameObject.SetActive(false);
                }
                paused = !paused;
            
        }
    }


    public void OpenCloseInventory()
    {
        if (InventoryCanvas != null)
        {
            // inventoryOpen starts false, so the first call always enables the canvas, whatever
            // its state in the scene.
            if (!inventoryOpen)
            {
                InventoryCanvas.enabled = true;
            }
            else
            {
                InventoryCanvas.enabled = false;
            }
            inventoryOpen = !inventoryOpen;

        }
    }

    public void OpenCloseMarket()
    {
        if (MarketCanvas != null)
        {
            if (!marketOpen)
            {
                MarketCanvas.enabled = true;
            }
            else
            {
                MarketCanvas.enabled = false;
            }
            // Like the inventory flag, marketOpen starts false, so the first call shows the
            // market.
            marketOpen = !marketOpen;

        }
    }

}
