/*
 * Plain data holder pairing a menu cell type with its BuoyData.
 */
using FairyGUI;
using UnityEngine;
using UnityEngine.UI;

namespace EducationUI
{
    /// <summary>
    /// 菜单解析数据
    /// </summary>
    public class MenuUIData
    {
        public MenuCellNodeType type;
        public BuoyData buoyData;//浮标

    }
}
