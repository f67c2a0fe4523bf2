/*
 * Forwards Unity's six 2D trigger and collision messages from a GameObject to its BodyUnit.
 * Contact also reads unit here to identify the other side of a hit.
 */
using UnityEngine;

public class UnitNode : MonoBehaviour
{
    public static string className = "UnitNode";

    /// <summary>
    /// Set by BodyUnit.createExtraParts and cleared by deleteExtraParts. It must be non-null
    /// whenever a physics message can arrive.
    /// </summary>
    public BodyUnit unit;

    public UnitNode()
    {

    }

    #region onCollision
    private void OnTriggerEnter2D(Collider2D other)
    {
        // Unity calls these private methods by name, and each one forwards to the public method of
        // the same name on unit.
        unit.OnTriggerEnter2D(other);
    }
    
    private void OnTriggerStay2D(Collider2D other)
    {
        unit.OnTriggerStay2D(other);
    }
    
    private void OnTriggerExit2D(Collider2D other)
    {
        unit.OnTriggerExit2D(other);
    }
    
    private void OnCollisionEnter2D(Collision2D coll)
    {
        unit.OnCollisionEnter2D(coll);
    }
    private void OnCollisionStay2D(Collision2D coll)
    {
        unit.OnCollisionStay2D(coll);
    }

    private void OnCollisionExit2D(Collision2D coll)
    {
        unit.OnCollisionExit2D(coll);
    }
    #endregion
}
