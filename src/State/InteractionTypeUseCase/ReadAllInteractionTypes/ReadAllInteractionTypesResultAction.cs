/*
 * Carries the interaction types read from the server to the reducer.
 */
using EcosystemMapGenerator.Core.Domain.Model;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.InteractionTypeUseCase.ReadAllInteractionTypes;

public record ReadAllInteractionTypesResultAction(List<InteractionType> InteractionTypes);
