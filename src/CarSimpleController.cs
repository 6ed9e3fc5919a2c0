using UnityEngine;

/// <summary>
/// The drive of a rival car.
/// </summary>
public class CarSimpleController : MonoBehaviour
{
}
