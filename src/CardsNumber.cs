/*
 * Holds one integer on a GameObject for other scripts to read.
 */
using UnityEngine;

public class CardsNumber : MonoBehaviour {

   public int number;
}
