/*
 * Request to save the given ecosystem's edits; UpdateEcosystemActionEffect PUTs it to the server.
 */
using EcosystemMapGenerator.Core.Domain.Model;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.UpdateEcosystem;

public class UpdateEcosystemAction
{
    public Ecosystem Ecosystem { get; }

    public UpdateEcosystemAction(Ecosystem ecosystem)
    {
        Ecosystem = ecosystem;
    }
}
