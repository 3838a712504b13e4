/*
 * A component whose only behaviour comes from SingletonBehaviour of its own type.
 */
using UnityEngine;

public class GameCenterController : SingletonBehaviour<GameCenterController> {
}
