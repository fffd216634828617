/*
 * Gives each role subclass of RoleBase its own values for the animation-index fields, such as
 * Crisis, Hit0, Skill0, Talk0 and WinIndex. Some classes set them in the constructor and others in
 * an init method that Start calls before base.Start, so the values are in place before the base
 * setup runs. Some set only a few fields or none, keeping whatever RoleBase assigns.
 */
using UnityEngine;

using DG.Tweening;
using UnityEngine.Events;

/// <summary>
/// Full set of indices 0 to 21, including all pose slots. LoseIndex and JumpUp are written out of
/// order, but their values 7 and 6 keep the sequence.
/// </summary>
public class Role_01_SailorMoon : RoleBase
{
    Role_01_SailorMoon()
    {
   
        Crisis = 0;
        Died = 1;
        Hit0 = 2;
        Hit1 = 3;
        Hit2 = 4;
        JumpDown = 5;
        LoseIndex = 7;
        JumpUp = 6;
        Pose00a = 8;
        Pose00b = 9;
        Pose01b = 10;
        Pose10a = 11;
        Pose10b = 12;
        Pose21a = 13;
        Pose21b = 14;
        Skill0 = 15;
        Skill1 = 16;
        Talk0 = 17;
        Talk1 = 18;
        Wait0 = 19;
        Wait1 = 20;
        WinIndex = 21;
    }

    /// <summary>
    /// Adds nothing beyond the base startup.
    /// </summary>
    public override void Start()
    {
        base.Start();

    }
}

/// <summary>
/// Same layout as the previous role up to 9, but only the Pose00 and Pose21 pairs exist, so Skill0
/// moves to 12.
/// </summary>
public class Role_02_SailorMercury : RoleBase
{
    Role_02_SailorMercury()
    {
        Crisis = 0;
        Died = 1;
        Hit0 = 2;
        Hit1 = 3;
        Hit2 = 4;
        JumpDown = 5;
        JumpUp = 6;
        LoseIndex = 7;
        Pose00a = 8;
        Pose00b = 9;
        Pose21a = 10;
        Pose21b = 11;
        Skill0 = 12;
        Skill1 = 13;
        Talk0 = 14;
        Talk1 = 15;
        Wait0 = 16;
        Wait1 = 17;
        WinIndex = 18;
    }

    public override void Start()
    {
        base.Start();
    }
}

/// <summary>
/// No Pose00 or Pose10 slots; the Pose21 pair takes 8 and 9 and Skill0 shifts to 10.
/// </summary>
public class Role_03_SailorMars : RoleBase
{
    Role_03_SailorMars()
    {
        Crisis = 0;
        Died = 1;
        Hit0 = 2;
        Hit1 = 3;
        Hit2 = 4;
        JumpDown = 5;
        LoseIndex = 7;
        JumpUp = 6;
        Pose21a = 8;
        Pose21b = 9;
        Skill0 = 10;
        Skill1 = 11;
        Talk0 = 12;
        Talk1 = 13;
        Wait0 = 14;
        Wait1 = 15;
        WinIndex = 16;
    }

    public override void Start()
    {
        base.Start();
    }
}

/// <summary>
/// Adds a Wait10 slot at 16, which pushes WinIndex to 17.
/// </summary>
public class Role_04_SailorJupiter : RoleBase
{

    Role_04_SailorJupiter()
    {
        Crisis = 0;
        Died = 1;
        Hit0 = 2;
        Hit1 = 3;
        Hit2 = 4;
        JumpDown = 5;
        LoseIndex = 7;
        JumpUp = 6;
        Pose00a = 8;
        Pose00b = 9;
        Skill0 = 10;
        Skill1 = 11;
        Talk0 = 12;
        Talk1 = 13;
        Wait0 = 14;
        Wait1 = 15;
        Wait10 = 16;
        WinIndex = 17;
    }

    public override void Start()
    {
        base.Start();
    }
}

/// <summary>
/// Has Pose10 pairs instead of Pose21, giving the same count as the second role, with WinIndex at
/// 18.
/// </summary>
public class Role_05_SailorVenus : RoleBase
{
    Role_05_SailorVenus()
    {
        Crisis = 0;
        Died = 1;
        Hit0 = 2;
        Hit1 = 3;
        Hit2 = 4;
        JumpDown = 5;
        LoseIndex = 7;
        JumpUp = 6;
        Pose00a = 8;
        Pose00b = 9;
        Pose10a = 10;
        Pose10b = 11;
        Skill0 = 12;
        Skill1 = 13;
        Talk0 = 14;
        Talk1 = 15;
        Wait0 = 16;
        Wait1 = 17;
        WinIndex = 18;
    }

    public override void Start()
    {
        base.Start();
    }
}

/// <summary>
/// Sets no indices and does not override Start, so every index comes from RoleBase.
/// </summary>
public class Role_06_SailorVenus3 : RoleBase
{
    public Role_06_SailorVenus3()
    {

    }
}

/// <summary>
/// Has no Died slot, so Hit0 starts at 1. The indices are assigned in init, which Start calls
/// before base.Start.
/// </summary>
public class Role_07_SailorMoon2 : RoleBase
{
    public Role_07_SailorMoon2()
    {

    }

    public void init()
    {
        Crisis = 0;
        Hit0 = 1;
        Hit1 = 2;
        Hit2 = 3;
        JumpDown = 4;
        LoseIndex = 6;
        JumpUp = 5;
        Skill0 = 7;
        Skill1 = 8;
        Talk0 = 9;
        Talk1 = 10;
        Wait0 = 11;
        Wait1 = 12;
        WinIndex = 13;
    }

    public override void Start()
    {
        init();
        base.Start();
    }
}

public class Role_08_SailorMars2 : RoleBase
{
    public Role_08_SailorMars2()
    {

    }

    public void init()
    {
        Crisis = 0;
        Hit0 = 1;
        Hit1 = 2;
        Hit2 = 3;
        JumpDown = 4;
        LoseIndex = 6;
        JumpUp = 5;
        Skill0 = 7;
        Skill1 = 8;
        Talk0 = 9;
        Talk1 = 10;
        Wait0 = 11;
        Wait1 = 12;
        WinIndex = 13;
    }

    public override void Start()
    {
        init();
        base.Start();
    }
}

/// <summary>
/// Has no Talk1 slot, so Wait0 is 10 and WinIndex is 12, one lower than the neighbouring roles.
/// </summary>
public class Role_09_SailorJupiter2 : RoleBase
{
    public Role_09_SailorJupiter2()
    {

    }

    public void init()
    {
        Crisis = 0;
        Hit0 = 1;
        Hit1 = 2;
        Hit2 = 3;
        JumpDown = 4;
        JumpUp = 5;
        LoseIndex = 6;
        Skill0 = 7;
        Skill1 = 8;
        Talk0 = 9;
        Wait0 = 10;
        Wait1 = 11;
        WinIndex = 12;
    }

    public override void Start()
    {
        init();
        base.Start();
    }
}


public class Role_10_SailorVenus2 : RoleBase
{
    public Role_10_SailorVenus2()
    {

    }

    public void init()
    {
        Crisis = 0;
        Hit0 = 1;
        Hit1 = 2;
        Hit2 = 3;
        JumpDown = 4;
        JumpUp = 5;
        LoseIndex = 6;
        Skill0 = 7;
        Skill1 = 8;
        Talk0 = 9;
        Talk1 = 10;
        Wait0 = 11;
        Wait1 = 12;
        WinIndex = 13;
    }

    public override void Start()
    {
        init();
        base.Start();
    }
}

/// <summary>
/// Overrides only Talk0 and Talk1, with 3 and 2 in that order.
/// </summary>
public class Role_11_Chiba : RoleBase
{
    Role_11_Chiba()
    {
        Talk0 = 3;
        Talk1 = 2;
    }

    public override void Start()
    {
        base.Start();
    }
}

/// <summary>
/// Skill0 takes index 0, ahead of the two talk slots.
/// </summary>
public class Role_12_Tuxedo : RoleBase
{
    Role_12_Tuxedo()
    {
        Skill0 = 0;
        Talk0 = 1;
        Talk1 = 2;
    }

    public override void Start()
    {
        base.Start();
    }
}



/// <summary>
/// Sets no indices; everything comes from RoleBase.
/// </summary>
public class Role_13_Tuxedoeye : RoleBase
{
    public Role_13_Tuxedoeye()
    {

    }
}

/// <summary>
/// Sets only Talk0 and Talk1 in the constructor and does not override Start.
/// </summary>
public class Role_14_Luna : RoleBase
{
    Role_14_Luna()
    {
        Talk0 = 1;
        Talk1 = 2;
    }
}


/// <summary>
/// Only Talk0 is set, through init before base.Start.
/// </summary>
public class Role_15_Artemis : RoleBase
{
    public Role_15_Artemis()
    {

    }

    public void init()
    {
        Talk0 = 1;
    }

    public override void Start()
    {
        init();
        base.Start();
    }
}

/// <summary>
/// Sets no indices and does not override Start.
/// </summary>
public class Role_16_Endymion : RoleBase
{
    public Role_16_Endymion()
    {

    }
}
