/// <summary>
/// 宠物: 琪琪(猫) 和 菲菲(狗)
/// </summary>
public enum PetType
{
    Kiki,
    Fifi,
}
