using UnityEngine;
using FairyGUI;
using EducationUI;

/// <summary>
/// The start: binds the UI packages, sets up sound and ads, then opens the current scene.
/// </summary>
public class Main : MonoBehaviour
{
    void Start()
    {
        EducationUIBinder.BindAll();
        CommonUI.CommonUIBinder.BindAll();
        GuideUI.GuideUIBinder.BindAll();
        ComingSoonUI.ComingSoonUIBinder.BindAll();
        RateUI.RateUIBinder.BindAll();
        RebirthUI.RebirthUIBinder.BindAll();
        UIPackage.AddPackage("EducationUI");
        UIPackage.AddPackage("CommonUI");

        SingletonData<SoundManager>.Instance.configAll();
        // The ad networks are made and start loading their ads.
        _ = SingletonData<AdsManager>.Instance;

        SingletonData<PopupManager>.Instance.ReloadEducationScene(SingletonData<SettingManager>.Instance.currentSceneName);
    }

    // Quitting keeps the progress, the gold of the last shearings too.
    void OnDestroy()
    {
        EducationNode.Instance.mainData.save();
    }
}
