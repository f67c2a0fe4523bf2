/*
 * Uses the main node as its own node and sets containsBox to the main node's area grown by 200 on
 * every side.
 */
using UnityEngine;

public class Space : Unit
{
    public Rect containsBox;

    protected override void createNode()
    {
        base.createNode();

        node = mainNode;
        nodeExist = true;

        Vector2 size = mainNode.size;

        float remain = 100;
        containsBox = new Rect();
        containsBox.xMin = 0 - 2 * remain;
        containsBox.xMax = size.x + 2 * remain;
        containsBox.yMin = 0 - 2 * remain;
        containsBox.yMax = size.y + 2 * remain;
    }
}
