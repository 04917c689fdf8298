/// <summary>
/// 场景物体种类（ObjectBase.objEnum），墙没有血量
/// </summary>
public enum ObjectEnum
{
    OBJ_Wall,
    OBJ_Enemy,
    OBJ_Boss,
    OBJ_Goods
}
