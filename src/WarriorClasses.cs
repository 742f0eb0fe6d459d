/*
 * Declares seventeen Fighter subclasses. Each has a parameterless constructor that chains to
 * Fighter's and an UpgradeLevel override that only calls the base version. None adds fields or
 * behaviour of its own, so every warrior levels up exactly as Fighter does. The types differ only
 * by class.
 */
using UnityEngine;

public class JennieWarrior : Fighter
{
    /// <summary>
    /// Writing base() explicitly does the same as the chaining C# performs when it is left out.
    /// </summary>
    public JennieWarrior()
        : base()
    {

    }

    /// <summary>
    /// Calls straight through, so the result is identical to Fighter.UpgradeLevel. A step specific
    /// to one warrior would go before or after this call.
    /// </summary>
    public override void UpgradeLevel()
    {
        base.UpgradeLevel();
    }
}

public class CleopatraWarrior : Fighter
{
    public CleopatraWarrior()
        : base()
    {

    }

    public override void UpgradeLevel()
    {
        base.UpgradeLevel();
    }
}

public class NickWarrior : Fighter
{
    public NickWarrior()
        : base()
    {

    }

    public override void UpgradeLevel()
    {
        base.UpgradeLevel();
    }
}

/// <summary>
/// NickWarrior1 through NickWarrior7 repeat the pattern of NickWarrior unchanged.
/// </summary>
public class NickWarrior1 : Fighter
{
    public NickWarrior1()
        : base()
    {

    }

    public override void UpgradeLevel()
    {
        base.UpgradeLevel();
    }
}

public class NickWarrior2 : Fighter
{
    public NickWarrior2()
        : base()
    {

    }

    public override void UpgradeLevel()
    {
        base.UpgradeLevel();
    }
}

public class NickWarrior3 : Fighter
{
    public NickWarrior3()
        : base()
    {

    }

    public override void UpgradeLevel()
    {
        base.UpgradeLevel();
    }
}

public class NickWarrior4 : Fighter
{
    public NickWarrior4()
        : base()
    {

    }

    public override void UpgradeLevel()
    {
        base.UpgradeLevel();
    }
}

public class NickWarrior5 : Fighter
{
    public NickWarrior5()
        : base()
    {

    }

    public override void UpgradeLevel()
    {
        base.UpgradeLevel();
    }
}

public class NickWarrior6 : Fighter
{
    public NickWarrior6()
        : base()
    {

    }

    public override void UpgradeLevel()
    {
        base.UpgradeLevel();
    }
}

public class NickWarrior7 : Fighter
{
    public NickWarrior7()
        : base()
    {

    }

    public override void UpgradeLevel()
    {
        base.UpgradeLevel();
    }
}

/// <summary>
/// NickWarrior10 through NickWarrior16 follow the same pattern, each with its own class name.
/// </summary>
public class NickWarrior10 : Fighter
{
    public NickWarrior10()
        : base()
    {

    }

    public override void UpgradeLevel()
    {
        base.UpgradeLevel();
    }
}

public class NickWarrior11 : Fighter
{
    public NickWarrior11()
        : base()
    {

    }

    public override void UpgradeLevel()
    {
        base.UpgradeLevel();
    }
}

public class NickWarrior12 : Fighter
{
    public NickWarrior12()
        : base()
    {

    }

    public override void UpgradeLevel()
    {
        base.UpgradeLevel();
    }
}
public class NickWarrior13 : Fighter
{
    public NickWarrior13()
        : base()
    {

    }

    public override void UpgradeLevel()
    {
        base.UpgradeLevel();
    }
}

public class NickWarrior14 : Fighter
{
    public NickWarrior14()
        : base()
    {

    }

    public override void UpgradeLevel()
    {
        base.UpgradeLevel();
    }
}

public class NickWarrior15 : Fighter
{
    public NickWarrior15()
        : base()
    {

    }

    public override void UpgradeLevel()
    {
        base.UpgradeLevel();
    }
}

public class NickWarrior16 : Fighter
{
    public NickWarrior16()
        : base()
    {

    }

    public override void UpgradeLevel()
    {
        base.UpgradeLevel();
    }
}
