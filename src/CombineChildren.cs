/*
 * Adds an empty component under the Mesh menu; it defines no behaviour.
 */
using UnityEngine;

[AddComponentMenu("Mesh/Combine Children")]
public class CombineChildren : MonoBehaviour
{

}
