/*
 * ShowMenu closes the current menu, if any, and then opens the given one; Start opens the menu set
 * in the inspector.
 */
using UnityEngine;

public class Menu_Manager : MonoBehaviour {
public Menu CurrentMenu;

    public void Start()
    {
        ShowMenu(CurrentMenu);
    }

    public void ShowMenu(Menu menu)
    {
        if (CurrentMenu != null)
            CurrentMenu.IsOpen = false;

        CurrentMenu = menu;
        CurrentMenu.IsOpen = true;
    }
}
