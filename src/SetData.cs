using UnityEngine;

/// <summary>
/// Shared game settings, read by other scripts as statics.
/// </summary>
public class SetData : MonoBehaviour {
    public static int setData0 = 0; //地雷の数0～
    public static int setData1 = 1; //個人戦かチーム戦か1 or 2
    /// <summary>
    /// PlayerTextMove cycles turns from 1 up to this value.
    /// </summary>
    public static int setData2 = 2; //プレイヤーの数
}
