namespace Business.Entities
{
    /// <summary>The outcome of the last lookup: a failed query sets Error and its message.</summary>
    public class ResultBE
    {
        public bool Error { get; set; }
        public string Mensaje { get; set; }
    }
}
