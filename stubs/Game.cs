// Stand-in for the game's own types: plain holders that the stand-in game fills.
using System.Collections.Generic;
using LLBML.Math;

public enum Team { RED, BLUE, YELLOW, GREEN, NONE }

public class World
{
    // Set while a match runs, else null.
    public static World instance;
    public Vector2f stageMin, stageMax;
    public List<BallEntity> balls = new();
}

public class EntityData
{
    public Vector2f position;
}

public class BallEntity
{
    public EntityData entityData = new();
    public PlayerEntity lastHitter;
    public PlayerEntity GetLastPlayerHitter() => lastHitter;
}

public class PlayerEntity
{
    public Team team;
    public Team GetTeam() => team;
}
