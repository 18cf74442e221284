/*
 * A single-method contract for a form that sets itself up and then shows itself.
 */
namespace BattConfig
{
  public interface BCIForm
  {
    void InitAndShow();
  }
}
