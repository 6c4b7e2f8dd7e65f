/*
 * Declares an empty class with no fields or methods.
 */
using UnityEngine;

namespace Irrelevant {
  public class Pingpongstone {
  }
}
