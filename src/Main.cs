using UnityEngine;
using FairyGUI;

/// <summary>
/// The start: binds the UI packages, sets up sound, ads and data, then opens the current scene.
/// </summary>
public class Main : MonoBehaviour
{
    void Start()
    {
        EducationUI.EducationUIBinder.BindAll();
        CommonUI.CommonUIBinder.BindAll();
        UIPackage.AddPackage("EducationUI");
        UIPackage.AddPackage("CommonUI");

        SingletonData<SoundManager>.Instance.configAll();
        var ads = SingletonData<AdsManager>.Instance;
        var time = NTPManger.Instance.doubleTime;
        // The razor switch as last set in the menu.
        if (Common.BoolFromUserDefaults(EducationUI.MenuCellNode.SwitchKeyFirst))
            EduParameter.CanShowBuoy = Common.BoolFromUserDefaults(EducationUI.MenuCellNode.SwitchKeyName);

        SingletonData<PopupManager>.Instance.ReloadEducationScene(SingletonData<SettingManager>.Instance.currentSceneName);
    }

    // Quitting keeps the progress, the gold of the last shearings too.
    void OnDestroy()
    {
        if (EducationUI.EducationNode.Instance != null)
            EducationUI.EducationNode.Instance.mainData.save();
        Common.SaveUserDefaults();
    }
}
