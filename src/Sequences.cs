using UnityEngine;
using DG.Tweening;

public class Sequences : MonoBehaviour
{
    public Transform target;
    void Start()
    {
        Sequence seq = DOTween.Sequence(); //create sequence
        seq.Append(target.DOMoveY(2, 1)); //move Y
        seq.Join(target.DORotate(new Vector3(0, 135, 0), 1)); //rotate
        seq.Append(target.DOScaleY(0.2f, 1)); // scale
        // Read after both appends, so the X move spans the full two seconds; loops are set
        // afterwards.
        seq.Insert(0, target.DOMoveX(4, seq.Duration(true)).SetRelative()); //move X, duration equals to total duration of sequence

        // Yoyo with 4 loops plays forward, back, forward, back, ending at the start pose.
        seq.SetLoops(4, LoopType.Yoyo);
    }
}
