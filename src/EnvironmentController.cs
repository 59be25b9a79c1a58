/*
 * Positions the scene dressing around a maze. InitEnvironment sets the base height below the maze,
 * stretches the force field between its start marker and the maze bottom, and scales every cloud
 * to the maze's X and Z size.
 */
using UnityEngine;

public class EnvironmentController : MonoBehaviour
{

    public Transform[] cameraPath;

    public float height = 10f;
    public Transform forceField;
    public Transform[] clouds;
    public Transform forceFieldStartPosition;
    public void InitEnvironment(Vector3 mazeBotomPosition, Vector3 mazeSize)
    {
        SetEnvironmentPosition(mazeBotomPosition);
        SetForceField(mazeBotomPosition);
        SetClouds(mazeSize);
    }

    public void SetForceField(Vector3 mazeBotomPosition)
    {
        // For example, a gap of 20 units gives a Y scale of 10, and the field is centred 10 units
        // above the start marker.
        var height = mazeBotomPosition.y - forceFieldStartPosition.position.y;
        forceField.localScale = new Vector3(forceField.localScale.x, height / 2, forceField.localScale.z);
        forceField.transform.position = forceFieldStartPosition.position + new Vector3(0, height/2, 0);
    }

    public void SetClouds(Vector3 mazeSize)
    {
        foreach (var cloud in clouds)
        {
            cloud.localScale = new Vector3(mazeSize.x, cloud.localScale.y, mazeSize.z);
        }
    }

    public void SetEnvironmentPosition(Vector3 mazeBotomPosition)
    {
        transform.position = mazeBotomPosition - new Vector3(0, height, 0);
    }


}
