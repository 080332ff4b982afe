/*
 * Carries an interaction that its effect posts to ecosystem/interaction; the server's reply then
 * updates or extends the current ecosystem.
 */
using EcosystemMapGenerator.Core.Domain.Model;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.CreateInteraction;

public class CreateInteractionAction
{
    public Interaction Interaction { get; }

    public CreateInteractionAction(Interaction interaction)
    {
        Interaction = interaction;
    }
}
