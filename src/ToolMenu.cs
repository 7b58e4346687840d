/*
 * Base class for tool-driven menus: it holds a progress bar and a pressed flag and declares
 * virtual hooks for subclasses to override; by default the hooks only log, and CheckToolMode
 * returns false.
 */
using UnityEngine;


public class ToolMenu : BaseMenu
{

    public UIProgressBar  prorgressBar;
    public bool isToolPressed;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    public virtual bool CheckToolMode(ToolScript tool)
    {
        return false;
    }

    public virtual void showItem(GameObject itemObject)
    {
        Debug.Log("Implementation Required in Child Class");
    }

    public virtual void hideItem(GameObject itemObject)
    {
        Debug.Log("Implementation Required in Child Class");
    }

    public virtual void unselectMode()
    {
        Debug.Log("Implementation Required in Child Class");
    }

    public virtual void ToolHitsDestination()
    {
        Debug.Log("Implementation Required in Child Class");
    }
}
