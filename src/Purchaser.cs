using UnityEngine;

/// <summary>
/// The store's purchases. The shop is not part of this code, and nothing here calls a member on it.
/// </summary>
public class Purchaser : MonoBehaviour
{
}
