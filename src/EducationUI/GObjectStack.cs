/*
 * Fixed integer indices for three node kinds, with Max giving their count.
 */
using FairyGUI;
using UnityEngine;
using UnityEngine.UI;
namespace EducationUI
{
    class GObjectStack
    {
        public static int FishNode = 0;
        public static int FoodCircleNode = 1;
        public static int GoldDropNode = 2;
        public static int Max = 3;
    }
}
