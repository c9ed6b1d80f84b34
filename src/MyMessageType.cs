using UnityEngine;

public enum MyMessageType
{
    /// <summary>
    /// 买摩托车3号
    /// </summary>
    BUY_MOTO_3,
    /// <summary>
    /// 买摩托车4号
    /// </summary>
    BUY_MOTO_4,
    /// <summary>
    /// 买摩托车5号
    /// </summary>
    BUY_MOTO_5,
    /// <summary>
    /// 买摩托车7号
    /// </summary>
    BUY_MOTO_7,
    /// <summary>
    /// 买方向盘3号
    /// </summary>
    BUY_DIR_3,
    /// <summary>
    /// 买方向盘4号
    /// </summary>
    BUY_DIR_4,
    /// <summary>
    /// 买方向盘5号
    /// </summary>
    BUY_DIR_5,
    /// <summary>
    /// 买一罐汽油
    /// </summary>
    BUY_ONE_GAS,
    /// <summary>
    /// 买满罐的汽油
    /// </summary>
    BUY_FULL_GAS,
    /// <summary>
    /// 买1号礼包
    /// </summary>
    BUY_GIFT_2,
    /// <summary>
    /// 买2号礼包
    /// </summary>
    BUY_GIFT_1,
    /// <summary>
    /// 购买完整级摩托车0号
    /// </summary>
    BUY_FULLLEVEL_MOTO_0,
    /// <summary>
    /// 购买完整级摩托车1号
    /// </summary>
    BUY_FULLLEVEL_MOTO_1,
    /// <summary>
    /// 购买完整级摩托车2号
    /// </summary>
    BUY_FULLLEVEL_MOTO_2,
    /// <summary>
    /// 购买完整级摩托车3号
    /// </summary>
    BUY_FULLLEVEL_MOTO_3,
    /// <summary>
    /// 购买完整级摩托车4号
    /// </summary>
    BUY_FULLLEVEL_MOTO_4,
    /// <summary>
    /// 购买完整级摩托车5号
    /// </summary>
    BUY_FULLLEVEL_MOTO_5,
    /// <summary>
    /// 购买完整级摩托车6号
    /// </summary>
    BUY_FULLLEVEL_MOTO_6,
    /// <summary>
    /// 购买完整级摩托车7号
    /// </summary>
    BUY_FULLLEVEL_MOTO_7,
    /// <summary>
    /// 购买加速金币
    /// </summary>
    BUY_JIASU_RMB,
    /// <summary>
    /// 购买地磊金币
    /// </summary>
    BUY_DILEI_RMB,
    /// <summary>
    /// 购买火箭金币
    /// </summary>
    BUY_HUOJIAN_RMB,
    /// <summary>
    /// 退出游戏
    /// </summary>
    EXIT_GAME = 101,
}
