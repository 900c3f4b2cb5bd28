/*
 * Empty abstract base component that UI screens such as ShopUI derive from.
 */
using UnityEngine;

public abstract class UIBase : MonoBehaviour
{

}
