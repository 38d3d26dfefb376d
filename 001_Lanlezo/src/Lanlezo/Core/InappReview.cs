/*
 * Provides a static Show whose empty body does nothing when called.
 */
using UnityEngine;
using Lanlezo.Core;

namespace Lanlezo.Core
{
  public class InappReview
  {
    public static void Show() { }
  }
}
