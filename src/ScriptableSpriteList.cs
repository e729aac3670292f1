using System.Collections.Generic;
using UnityEngine;

public class ScriptableSpriteList : ScriptableObject
{
    [SerializeField] private List<Sprite> _spriteList = new List<Sprite>();

    public List<Sprite> SpriteList => _spriteList;
}
