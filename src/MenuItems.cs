/*
 * Declares an empty MenuItems class with no members or behaviour.
 */
using UnityEngine;

public class MenuItems
{

}
