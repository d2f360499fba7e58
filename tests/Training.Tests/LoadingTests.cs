/*
 * Runs on the UI thread through Host.Run. It checks that the add-in's shared training module maps
 * each of nine command keys to a command with the same Name and is visible under the admin
 * sign-in. It then cuts the admin row's rights with ActAs and builds a second module, which must
 * be hidden and return no explorer.
 */
using BrariVan.Application.Framework.AOM;
using BrariVan.Application.TechnicianClient.AddIn.Training;
using Xunit;

namespace Training.Tests
{
    public class LoadingTests
    {
        [Fact]
        public void TheModuleHoldsItsNineCommandsAndIsVisibleOnlyWithViewTraining()
        {
            Host.Run(() =>
            {
                TrainingModule module = TrainingAddIn.Instance.TrainingModule;
                string[] names = { "OpenCourse", "NewCourse", "OpenUserCourseHistory", "PrintCourseHistory", "EmailUser", "SearchUsers", "NewCourseEnrollment", "DeleteCourseEnrollment", "OpenCourseEnrollment" };
                foreach (string name in names)
                {
                    Assert.Equal(name, module.Commands[name].Name);
                }
                Assert.True(module.IsVisible);

                using (Host.ActAs(false, ""))
                {
                    // The module is built and initialized inside the ActAs block so that it sees
                    // the reduced rights, while the shared instance above keeps its admin state.
                    TrainingModule guestModule = new TrainingModule(TrainingAddIn.Instance);
                    guestModule.Initialize();
                    Assert.False(guestModule.IsVisible);
                    Assert.Null(guestModule.CreateExplorer(null));
                    guestModule.Dispose();
                }
            });
        }
    }
}
