/// <summary>
/// Names the slots an item can be equipped to, from helmet to legs.
/// </summary>
public enum EquipPart { Helmet, RightHand, LeftHand, Body, Legs }
