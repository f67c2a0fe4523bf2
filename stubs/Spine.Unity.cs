// Stand-in for Spine's Unity component: a MonoBehaviour holding its skeleton.
using UnityEngine;
namespace Spine.Unity
{
public class SkeletonAnimation : MonoBehaviour
{
    public Skeleton skeleton { get; set; } = new Skeleton();
}
}
