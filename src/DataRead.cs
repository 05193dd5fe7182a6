namespace RVServer
{
    /// <summary>
    /// Receives one reader event, as DataManager.proccessData does.
    /// </summary>
    public delegate void DataRead(object sender);
}
