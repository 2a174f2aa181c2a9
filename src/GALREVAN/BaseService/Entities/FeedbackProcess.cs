namespace GALREVAN.BaseService.Entities
{
    /// <summary>
    /// One step of handling a feedback, stored as JSON in Feedback.FeedbackProcessesJson.
    /// </summary>
    public class FeedbackProcess
    {
        public DateTime ProcessedDate { get; set; }
        public string Username { get; set; }
        public int Status { get; set; }
        public string Content { get; set; }
    }
}
