/*
 * A payload-free action; dispatching it makes its effect fetch the user.
 */
namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.ApplicationUserUseCase.ReadApplicationUser;

public class ReadApplicationUserAction
{

}
