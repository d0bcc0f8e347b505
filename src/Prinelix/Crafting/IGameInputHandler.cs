/*
 * Input handler that receives an IGameInputController through Initialize, with CheckInput as its
 * input-processing entry point.
 */
namespace Prinelix.Crafting
{
	public interface IGameInputHandler
	{
		void Initialize( IGameInputController controller );
		void CheckInput();
	} 
}
