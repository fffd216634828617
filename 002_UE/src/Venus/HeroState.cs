namespace Venus
{
    /// <summary>
    /// Spine 角色 (boss, 小怪, 角色) 的动画状态; AnimatorBase.Play maps each state to its clip.
    /// NONE is the state before the first Play.
    /// </summary>
    public enum HeroState
    {
        NONE = 0,
        IDLE,
        ATTACK,
        BYATTACK,
        Died,
        MOVE,
        YUN,
        YUN_2,
        YUN_3,
        PROVOKE,
        Tiao,
        FangYu,
        Yun_Back,
        DiaoLuo,
        IN,
        OUT,
        ZBMove,
        DIEDXG,
        HURT_2
    }
}
