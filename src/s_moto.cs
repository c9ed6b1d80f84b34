//摩托车表
public class s_moto
{
    public string m_name;               //模型名
    public string m_show_name;          //显示名
    public string m_anim;               //车手动作
    public int m_gold;                  //金币价格
    public float m_rmb;                 //人民币价格
    public float m_speed;               //速度
    public float m_force;               //动力
    public float m_controllability;     //操控
}
