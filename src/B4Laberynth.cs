/*
 * Holds a list of start-position transforms in a public field.
 */
using System.Collections.Generic;
using UnityEngine;

public class B4Laberynth : MonoBehaviour
{
    public List<Transform> listPosInit;
}
