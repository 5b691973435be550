/*
 * Unity component whose only field holds a reference to a Unit on its GameObject.
 */
using UnityEngine;

public class UnitRef : MonoBehaviour
{
    public Unit ContainUnit;
}
