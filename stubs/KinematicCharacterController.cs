// Stand-in for the Kinematic Character Controller asset's example player: what the spawner sets, and a camera that
// follows the character. Nothing of the asset's movement: the character stays where it is spawned.
using UnityEngine;

namespace KinematicCharacterController.Examples
{
    public class ExampleCharacterController : MonoBehaviour
    {
        public float MaxStableMoveSpeed = 10f;
    }

    /// <summary>
    /// Holder of the player's camera, placed at an offset from the character and pitched down.
    /// </summary>
    public class CharacterCamera : MonoBehaviour
    {
        public Camera Camera;
        public Vector3 followOffset;
        public float pitch;
    }

    public class ExamplePlayer : MonoBehaviour
    {
        public ExampleCharacterController Character;
        public CharacterCamera CharacterCamera;
        public int playerId;

        private void LateUpdate()
        {
            var character = Character.transform;
            CharacterCamera.transform.position = character.position + character.rotation * CharacterCamera.followOffset;
            CharacterCamera.transform.rotation = Quaternion.Euler(new Vector3(CharacterCamera.pitch, character.rotation.eulerAngles.y, 0f));
        }
    }
}
