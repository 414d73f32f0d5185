//星球(SpaceDistance 表的 place 列)
public enum SpaceDistanceType
{
    HONGXING,
    MUXING,
    TAIYANGXING,
    TIANWANGXING,
    HAIWANGXING,
    MUWANGXING,
    SATURNXING
}

//距离单位(SpaceDistance 表的 type 列)
public enum ValueType
{
    KILOMETER,
    LIGHTYEAR
}
