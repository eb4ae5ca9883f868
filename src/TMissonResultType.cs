public struct TMissonResultType
{
}
