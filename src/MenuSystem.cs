/*
 * Declares an empty component whose members all come from its Singleton<MenuSystem> base.
 */
using UnityEngine;
public class MenuSystem : Singleton<MenuSystem>
{

}
