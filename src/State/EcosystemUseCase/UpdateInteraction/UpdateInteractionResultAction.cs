/*
 * Carries the interaction the server accepted; the reducer copies its endpoints, type,
 * cardinality, label and references onto the stored one.
 */
using EcosystemMapGenerator.Core.Domain.Model;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.UpdateInteraction;

public class UpdateInteractionResultAction
{
    public Interaction Interaction { get; }

    public UpdateInteractionResultAction(Interaction interaction)
    {
        Interaction = interaction;
    }
}
