/*
 * Holds an effect object and an attack point set in the inspector, with no methods.
 */
using UnityEngine;
using Spine.Unity;

public class Special : MonoBehaviour
{
    public GameObject EffSpecial;
    public Transform pointAtk;
}
