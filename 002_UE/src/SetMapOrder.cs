/*
 * A component whose Start and Update methods have empty bodies.
 */
using DG.Tweening;
using UnityEngine;

public class SetMapOrder : MonoBehaviour
{

    private void Start()
    {

    }

    private void Update()
    {

    }
}
