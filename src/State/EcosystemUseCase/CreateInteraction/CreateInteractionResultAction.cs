/*
 * Carries the interaction as returned by the server to the reducer that updates or adds it by Id.
 */
using EcosystemMapGenerator.Core.Domain.Model;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.CreateInteraction;

public class CreateInteractionResultAction
{
    public Interaction Interaction { get; }

    public CreateInteractionResultAction(Interaction interaction)
    {
        Interaction = interaction;
    }
}
