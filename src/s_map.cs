using System.Collections;

//赛道表
public class s_map
{
    public string m_name;               //场景名
    public string m_show_name;          //显示名
    public string m_minmap;             //小地图
    public string m_point;              //路标点前缀
    public string m_swa;                //出发点前缀
    public ArrayList m_performance = new ArrayList();  //NPC速度
    public int m_npc_moto;              //NPC摩托车
    public int m_reward;                //奖励
}
