/*
 * Holds one ghost-trail snapshot to draw: its mesh, transform matrix and material, plus age, fade
 * and alpha values, with alpha starting fully opaque.
 */
using UnityEngine;

public class AboutVFXGhostItem
{

    public Mesh Mesh;
    public Matrix4x4 Matrix;
    public Material Mat;
    public float Age;	  //时间累加/刷新时间
    public float FadeLerp;	//时间累加
    public float Alpha = 1f;
    public AboutVFXGhostItem(Mesh _Mesh, Matrix4x4 _Matrix, Material _Mat) {
        Mesh = _Mesh;
        Matrix = _Matrix;
        Mat = _Mat;
    }
}
