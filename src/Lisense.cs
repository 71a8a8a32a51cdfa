namespace GardaBex
{
    // Licence information handed to the migration dialogs (its plan; empty for the trial).
    public class Lisense
    {
        public string Plan { get; set; }
    }
}
