public struct TPushFightHum
{
}
