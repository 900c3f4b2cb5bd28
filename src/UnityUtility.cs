/*
 * Declares an empty UnityUtility class with no members.
 */
using UnityEngine;

public class UnityUtility {

}
