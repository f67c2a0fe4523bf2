/*
 * Holds the multipliers that createFixtureByNode applies to a child graph's position: x is kept
 * and y is negated.
 */
using UnityEngine;

public class BodyUnitFixture
{
    public const float OffsetRateX = 1f;
    public const float OffsetRateY = -1f;

    public BodyUnitFixture()
    {

    }
}
