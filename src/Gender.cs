public enum Gender
{
    /// <summary>
    /// Values are explicit, so reordering members keeps their numbers.
    /// </summary>
    UNKNOW = 0,  // 不明
    MALE = 1,  // 男
    FEMALE = 2,  // 女
}
