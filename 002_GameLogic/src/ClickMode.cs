namespace GameLogic
{
    /// <summary>
    /// What a click on a cell does: paint it in the selected colour or mark it with a dot (the cell
    /// is not of the selected colour).
    /// </summary>
    public enum ClickMode
    {
        SetColor,
        SetDot
    }
}
