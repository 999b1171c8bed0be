/// <summary>
/// Enumerates room kinds with fixed integer values zero to five.
/// </summary>
public enum RoomType {
    TIPO_SALA_BASE = 0,
    TIPO_SALA_START = 1,
    TIPO_SALA_BOSS = 2,
    TIPO_SALA_ITEM = 3,
    TIPO_SALA_HAB = 4,
    TIPO_SALA_EMPTY = 5
}
