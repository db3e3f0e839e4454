namespace Ixvetia.EnergyServer.Alarm
{
    /// <summary>
    /// One mail to send; kept as JSON in the report folder while delivery fails.
    /// </summary>
    class EmailContentMessage
    {
        public string Subject { get; set; }

        public string Body { get; set; }

        public bool IsBodyHtml { get; set; }

        public string AttachedFile { get; set; }

        public override string ToString()
        {
            return string.Format("Subject={0}::IsBodyHtml={1}::AttachedFile={2}", Subject, IsBodyHtml, AttachedFile);
        }
    }
}
