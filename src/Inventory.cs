/*
 * Inventory asset type created from the editor's Create menu, with empty methods.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "inventory", menuName = "Inventory/Object")]
public class Inventory : ScriptableObject
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
