using System;
using BrariVan.Application.Framework.AOM;
using BrariVan.Application.TechnicianClient.AddIn.Training;

namespace TrainingClient
{
    /// <summary>
    /// Starts the host stand-in with the training add-in: TrainingClient.exe [technician] [database].
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            string technician = args.Length > 0 ? args[0] : "admin";
            string database = args.Length > 1 ? args[1] : "training.db";
            TDE.Run(technician, database, new TrainingAddIn());
        }
    }
}
