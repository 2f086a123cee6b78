namespace ValneTia.ObjectMapping
{
/// <summary>
/// Dirction of mapping
/// </summary>
public enum ObjectMappingDirection
{
/// <summary>
/// MapFrom the source type
/// </summary>
MapTo,

/// <summary>
/// MapTo the source type
/// </summary>
MapFrom,
}
}
