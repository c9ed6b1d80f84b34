//车手表
public class s_directer
{
    public string m_name;               //模型名
    public string m_show_name;          //显示名
    public int m_gold;                  //金币价格
    public float m_rmb;                 //人民币价格
    public float m_tili;                //体力恢复
    public float m_jiqiao;              //加速技巧
    public float m_pinghen;             //平衡能力
}
