/// <summary>
/// Shared option lists: comparison kinds for float and int conditions, map and linkable-element
/// kinds for the link system, mission kinds, language, AI difficulty, item slots, and the Motion
/// modes that IJoint's Do methods mirror one for one.
/// </summary>
public enum FloatConditionType
{
    Greater,
    Less
}

public enum IntConditionType
{
    Greater,
    Less,
    Equal,
    NotEqual
}

#region ========================LinkSystem========================

public enum MapType
{
    Forest,
    Cavern,
    Desert
}

public enum LinkableElementType
{
    Building,
    LandAnimal,
    FlyingAnimal,
    SkyElement
}

#endregion

#region ========================MissionSystem========================

public enum MissionType
{
    Login,
    Distance,
    DistanceTotal,
    PlayNumber,
    PlayTime,
    SpecialThing,
}
#endregion

public enum Language
{
    Chinese,
    English
}

public enum AILevel
{
    Simple,
    Middle,
    Hard
}

public enum ItemName
{
    Item1,
    Item2,
    Item3,
    Item4,
    Item5
}

public enum Motion
{
    Not,
    UniformFallMotion,
    ProjectileMotion,
    RopeMotion,
    SprintMotion
}
