namespace Calrivex.Meta.Presentation {
    public enum VerticalTypeEnum
    {
        Top = 0,
        Center = 1,
        Bottom = 2
    }
}
