/*
 * Carries the ecosystem fetched by ReadEcosystemActionEffect; the reducer copies its scalar fields
 * onto the current ecosystem.
 */
using EcosystemMapGenerator.Core.Domain.Model;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.ReadEcosystem
{
    public class ReadEcosystemResultAction
    {
        public Ecosystem Ecosystem { get; }

        public ReadEcosystemResultAction(Ecosystem ecosystem)
        {
            Ecosystem = ecosystem;
        }
    }
}
