/*
 * Empty marker component; colliders carrying it make bottles break or play impact sounds.
 */
using UnityEngine;

public class CanBreakThings : MonoBehaviour { }
