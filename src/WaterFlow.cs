/*
 * Scrolls the material's main texture so the surface appears to flow. The offset grows linearly
 * with time since startup at m_SpeedU and m_SpeedV units per second.
 */
using UnityEngine;

public class WaterFlow : MonoBehaviour
{
    //水面が流れるスピードU
    public float m_SpeedU = 0.1f;
    //水面が流れるスピードV
    public float m_SpeedV = -0.1f;

    //毎フレーム呼び出し
    void Update()
    {
        //Ｕのオフセット量を決める
        float ofsU = Time.time * m_SpeedU;
        //Ｖのオフセット量を決める
        float ofsV = Time.time * m_SpeedV;

        // An object with no Renderer does nothing.
        if (GetComponent<Renderer>()) {
            //オフセットを設定する
            GetComponent<Renderer>().material.mainTextureOffset = new Vector2(ofsU, ofsV);
        }
    }
}
