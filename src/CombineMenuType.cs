public enum CombineMenuType
{
}
