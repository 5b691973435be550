/*
 * An empty component; it holds no fields and runs no code of its own.
 */
using UnityEngine;

public class LootEqTrigger : MonoBehaviour {

}
