/*
 * Request to load the single ecosystem whose Id is given.
 */
namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.ReadEcosystem
{
    public class ReadEcosystemAction
    {
        public string Id { get; }

        public ReadEcosystemAction(string id)
        {
            Id = id;
        }
    }
}
