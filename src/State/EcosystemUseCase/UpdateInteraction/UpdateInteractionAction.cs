/*
 * Request to save the given interaction; UpdateInteractionActionEffect PUTs it and dispatches a
 * result only if the server agrees.
 */
using EcosystemMapGenerator.Core.Domain.Model;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.UpdateInteraction;

public class UpdateInteractionAction
{
    public Interaction Interaction { get; }

    public UpdateInteractionAction(Interaction interaction)
    {
        Interaction = interaction;
    }
}
