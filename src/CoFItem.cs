/*
 * Item subtype carrying an extra private type string.
 */
using UnityEngine;

public class CoFItem : Item {
    string type;
}
