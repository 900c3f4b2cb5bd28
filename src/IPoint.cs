/*
 * Point-mass contract covering reset, force applied in a given Space, translation, a move step,
 * and a constraint pass that returns a float.
 */
using UnityEngine;

//质点接口
public interface IPoint
{
    void ResetPhysx();
    void AddForce(Vector2 force, Space space);
    void Translate(Vector2 v);
    void Move();
    float Constraints();
}
