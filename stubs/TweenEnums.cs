// Stand-in for the tween plug-in's option enums, with the members the code uses. Tweens here are
// always linear, and loops add the change again (LoopType.Incremental).
namespace DG.Tweening
{
    public enum PathType { CatmullRom }
    public enum PathMode { Full3D }
    public enum Ease { Linear }
    public enum LoopType { Incremental }
}
