/*
 * Starts two endless yoyo tweens when the scene starts: cubeA uses the DOMove shortcut, and cubeB
 * uses a generic getter/setter tween on its position.
 */
using UnityEngine;
using DG.Tweening;

public class Basics : MonoBehaviour {
    public Transform cubeA;
    public Transform cubeB;

    void Start()
    {
        DOTween.Init(false, true, LogBehaviour.ErrorsOnly);

        cubeA.DOMove(new Vector3(-2, 2, 0), 1).SetRelative().SetLoops(-1, LoopType.Yoyo);
        // SetRelative treats the end value as an offset. Each cube therefore swings for one second
        // each way between its start position and the start plus (-2, 2, 0).
        DOTween.To(() => cubeB.position, x => cubeB.position = x, new Vector3(-2, 2, 0), 1).SetRelative().SetLoops(-1, LoopType.Yoyo);
    }
}
