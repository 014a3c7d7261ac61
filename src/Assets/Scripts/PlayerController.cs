/*
 * Moves a snake head along Waypoint objects and trails body parts behind it. Update reads swipes
 * and, once a first swipe toward open ground has started the run, moves the head by the
 * swipe-boosted speed. Move places the head on each waypoint it reaches, and ChooseDirection picks
 * the next heading, turning to a swiped side only at a Selector. Every head position goes, with
 * its time, into the parallel lists track and trackTimes. UpdateBody walks these lists to space
 * the parts, and RestoreSnakeAtPreviousState cuts them back to rewind. Speed stays zero until
 * SetMoveSpeed is called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// The snake: steered by swipes, runs along the maze's paths, its body follows the track of its head
public class PlayerController : MonoBehaviour
{
    public GameManager gameManager;
    public MazeBuilder mazeBuilder;
    public GameObject head;
    public Animator mouthAnimator;

    public GameObject bodyPartTemplate;
    public int startBodyParts;
    public float bodyPartSpacing;
    public float tailRadius;
    public float minSwipeDistance;
    public float rewindSeconds;

    float moveSpeed;
    float swipeSpeedBoost;
    float currentSpeed;
    bool isMoving;
    bool hasStarted;
    Vector3 direction;
    /// <summary>
    /// A swipe not yet used: it is taken, then cleared, at the next Selector where its side is
    /// open; zero means none, and other waypoint types leave it pending.
    /// </summary>
    Vector3 lastSwipe;
    string snakeColorType;

    bool isSwiping;
    Vector3 swipeStartPos;

    Waypoint[] waypoints;
    List<GameObject> bodyParts = new List<GameObject>();
    /// <summary>
    /// Head positions, oldest first; trackTimes holds the Time.time of each at the same index, and
    /// the two lists always grow and shrink together.
    /// </summary>
    List<Vector3> track = new List<Vector3>();
    List<float> trackTimes = new List<float>();

    void Start()
    {
        head.transform.position = mazeBuilder.GetPlayerSpawnPosition();
        for (int i = 0; i < startBodyParts; i++)
        {
            AddBodyPart();
        }
        AddTrackPoint(head.transform.position);
    }

    void Update()
    {
        ReadSwipe();

        if (isMoving)
        {
            // A swipe sets the speed to moveSpeed + boost, and this line removes boost per second,
            // so the extra fades within one second: with speed 5 and boost 2 the snake runs at 7,
            // then 6 half a second later, then 5.
            currentSpeed = Mathf.MoveTowards(currentSpeed, moveSpeed, swipeSpeedBoost * Time.deltaTime);
            Move(currentSpeed * Time.deltaTime);
            UpdateBody();
        }
    }

    // STEERING

    void ReadSwipe()
    {
        if (!gameManager.swipeInputReceiver.activeInHierarchy)
        {
            isSwiping = false;
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            isSwiping = true;
            swipeStartPos = Input.mousePosition;
        }

        if (!isSwiping)
        {
            return;
        }

        Vector3 drag = Input.mousePosition - swipeStartPos;
        // One drag gives one swipe, fired on the frame the drag reaches minSwipeDistance; the
        // longer screen axis wins, a tie goes vertical, and screen up means world forward (+z).
        if (drag.magnitude >= minSwipeDistance)
        {
            isSwiping = false;
            if (Mathf.Abs(drag.x) > Mathf.Abs(drag.y))
            {
                Swipe(drag.x > 0 ? Vector3.right : Vector3.left);
            }
            else
            {
                Swipe(drag.y > 0 ? Vector3.forward : Vector3.back);
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            isSwiping = false;
        }
    }

    void Swipe(Vector3 swipeDir)
    {
        Debug.Log("PLAYER CONTROLLER >> Swipe " + swipeDir);
        lastSwipe = swipeDir;
        currentSpeed = moveSpeed + swipeSpeedBoost;

        // A swipe toward a blocked side leaves the snake still; the starting swipe is then cleared
        // so the first junction does not reuse it.
        if (!hasStarted && IsPathOpen(head.transform.position, swipeDir))
        {
            hasStarted = true;
            isMoving = true;
            direction = swipeDir;
            lastSwipe = Vector3.zero;
            waypoints = FindObjectsOfType<Waypoint>();
            Debug.Log("PLAYER CONTROLLER >> Snake starts moving " + direction);
        }
    }

    bool IsPathOpen(Vector3 pos, Vector3 dir)
    {
        RaycastHit hit;
        // From a head at (0,0,0) swiping right, the ray starts at (3.5,3,0) and finds Ground down
        // to y = -7.
        Vector3 from = pos + dir * 3.5f + new Vector3(0, 3, 0);
        return Physics.Raycast(new Ray(from, Vector3.down), out hit, 10, LayerMask.GetMask("Ground"));
    }

    // RUNNING

    void Move(float distance)
    {
        Vector3 pos = head.transform.position;
        // One frame may cross several waypoints: the head is placed on each, a track point is
        // logged there so the body bends at that spot, and the rest of the distance goes on in the
        // new heading.
        while (distance > 0 && isMoving)
        {
            float along;
            Waypoint wp = NextWaypoint(pos, distance, out along);
            if (wp == null)
            {
                pos += direction * distance;
                break;
            }

            pos += direction * along;
            distance -= along;
            AddTrackPoint(pos);
            Vector3 newDir = ChooseDirection(wp);
            if (newDir == Vector3.zero)
            {
                Debug.Log("PLAYER CONTROLLER >> Dead end at " + wp.gameObject.name);
                isMoving = false;
            }
            else
            {
                direction = newDir;
            }
        }
        head.transform.position = pos;
        head.transform.rotation = Quaternion.LookRotation(direction);
        AddTrackPoint(pos);
    }

    Waypoint NextWaypoint(Vector3 pos, float maxDistance, out float along)
    {
        Waypoint nearest = null;
        along = maxDistance;
        foreach (Waypoint wp in waypoints)
        {
            if (wp == null)
            {
                continue;
            }
            Vector3 toWp = wp.transform.position - pos;
            toWp.y = 0;
            float ahead = Vector3.Dot(toWp, direction);
            // Takes the closest waypoint ahead within reach, ignoring height, more than 0.001
            // ahead so the one the head stands on is skipped, and under 0.05 off the line. Heading
            // right from (0,0,0) with 0.5 to go, a waypoint at (0.3,0,0.02) is taken, and the head
            // lands on the line at (0.3,0,0).
            if (ahead > 0.001f && ahead <= along && (toWp - direction * ahead).magnitude < 0.05f)
            {
                nearest = wp;
                along = ahead;
            }
        }
        return nearest;
    }

    Vector3 ChooseDirection(Waypoint wp)
    {
        List<Vector3> open = new List<Vector3>();
        if (wp.up) open.Add(Vector3.forward);
        if (wp.right) open.Add(Vector3.right);
        if (wp.down) open.Add(Vector3.back);
        if (wp.left) open.Add(Vector3.left);
        open.Remove(-direction); // never turn back into itself

        // A swipe for a closed side, or for the way back, is not used here and stays pending for a
        // later Selector.
        if (wp.wpType == "Selector")
        {
            if (lastSwipe != Vector3.zero && open.Contains(lastSwipe))
            {
                Vector3 swiped = lastSwipe;
                lastSwipe = Vector3.zero;
                return swiped;
            }
        }
        // A Corner skips this keep-straight check and takes the first open side in the order
        // forward, right, back, left, even when that is straight ahead. Elsewhere that order is
        // used only when straight is closed, and a None waypoint stops the snake instead.
        if (wp.wpType != "Corner" && open.Contains(direction))
        {
            return direction;
        }
        return open.Count > 0 && wp.wpType != "None" ? open[0] : Vector3.zero;
    }

    // BODY

    void AddTrackPoint(Vector3 pos)
    {
        track.Add(pos);
        trackTimes.Add(Time.time);

        // keep what the body and a rewind need
        float needed = (bodyParts.Count + 2) * bodyPartSpacing;
        float length = 0;
        int i = track.Count - 1;
        // Trimming stops at the newest point that is both at least needed back along the track and
        // older than rewindSeconds + 0.5 s. The two extra spacings let a part added by AddBodyPart
        // find track behind it at once.
        while (i > 0 && (length < needed || trackTimes[i] > Time.time - rewindSeconds - 0.5f))
        {
            length += Vector3.Distance(track[i], track[i - 1]);
            i--;
        }
        if (i > 0)
        {
            track.RemoveRange(0, i);
            trackTimes.RemoveRange(0, i);
        }
    }

    void UpdateBody()
    {
        int part = 0;
        float walked = 0;
        for (int i = track.Count - 1; i > 0 && part < bodyParts.Count; i--)
        {
            float segment = Vector3.Distance(track[i], track[i - 1]);
            // Part k sits (k + 1) spacings back along the track: with spacing 1 and newest points
            // (5,0,0), (3,0,0), (3,0,-4), parts 0, 1 and 2 go to (4,0,0), (3,0,0) and (3,0,-1).
            while (part < bodyParts.Count && walked + segment >= (part + 1) * bodyPartSpacing)
            {
                float t = ((part + 1) * bodyPartSpacing - walked) / segment;
                bodyParts[part].transform.position = Vector3.Lerp(track[i], track[i - 1], t);
                bodyParts[part].SetActive(true);
                part++;
            }
            walked += segment;
        }
        // the parts that the track does not reach yet are still inside the head
        for (; part < bodyParts.Count; part++)
        {
            bodyParts[part].SetActive(false);
        }
    }

    public void AddBodyPart()
    {
        GameObject newPart = Instantiate(bodyPartTemplate);
        // Parts start hidden until the track reaches them; only the newest part keeps the
        // PlayerTail tag and tailRadius.
        newPart.SetActive(false);
        if (bodyParts.Count > 0)
        {
            GameObject oldTail = bodyParts[bodyParts.Count - 1];
            oldTail.tag = "PlayerBody";
            oldTail.GetComponent<SphereCollider>().radius = bodyPartTemplate.GetComponent<SphereCollider>().radius;
        }
        newPart.tag = "PlayerTail";
        newPart.GetComponent<SphereCollider>().radius = tailRadius;
        newPart.name = "BodyPart_" + bodyParts.Count;
        bodyParts.Add(newPart);
    }

    public int GetBodyPartsNumber()
    {
        return bodyParts.Count;
    }

    // the head and the body go back where they stood a moment ago, and run again after the countdown
    public void RestoreSnakeAtPreviousState()
    {
        int i = track.Count - 1;
        // With rewindSeconds 1 and the latest point at time 10, the head goes back to the last
        // point logged at or before 9, or to the oldest kept point.
        float rewindTo = trackTimes[i] - rewindSeconds;
        while (i > 0 && trackTimes[i] > rewindTo)
        {
            i--;
        }
        track.RemoveRange(i + 1, track.Count - i - 1);
        trackTimes.RemoveRange(i + 1, trackTimes.Count - i - 1);
        for (int j = i; j > 0; j--)
        {
            if (track[j] != track[j - 1])
            {
                direction = (track[j] - track[j - 1]).normalized;
                break;
            }
        }
        head.transform.position = track[i];
        lastSwipe = Vector3.zero;
        isMoving = false;
        UpdateBody();
        Debug.Log("PLAYER CONTROLLER >> Snake restored at " + track[i]);

        float countdownDelay = 1f;
        // The countdown and the restart wait the same delay; SetIsMoving resumes only a run that
        // has started.
        gameManager.StartCoroutine(gameManager.RespawnCountdown(countdownDelay));
        StartCoroutine(MoveAgainAfter(countdownDelay));
    }

    IEnumerator MoveAgainAfter(float delay)
    {
        yield return new WaitForSeconds(delay);
        SetIsMoving(true);
    }

    public IEnumerator PlayEndMapAnimation()
    {
        Debug.Log("PLAYER CONTROLLER >> End map animation");
        OpenMouth();
        // Each part, tail first, shrinks through four scales, one per frame, and is then hidden.
        for (int i = bodyParts.Count - 1; i >= 0; i--)
        {
            Transform partTransform = bodyParts[i].transform;
            for (float scale = 1; scale > 0; scale -= 0.25f)
            {
                partTransform.localScale = Vector3.one * scale;
                yield return null;
            }
            bodyParts[i].SetActive(false);
        }
        CloseMouth();
    }

    // SETTINGS

    public void SetMoveSpeed(float speed)
    {
        moveSpeed = speed;
        currentSpeed = speed;
    }

    public void SetSwipeSpeedBoost(float boost)
    {
        swipeSpeedBoost = boost;
    }

    public void SetIsMoving(bool state)
    {
        isMoving = state && hasStarted;
    }

    public void ToggleCollision(bool state)
    {
        head.GetComponent<SphereCollider>().enabled = state;
    }

    public void SetSnakeColorType(string type)
    {
        snakeColorType = type;
        Debug.Log("PLAYER CONTROLLER >> Snake color type = " + type);
    }

    public string GetSnakeColorType()
    {
        return snakeColorType;
    }

    // MOUTH

    public void OpenMouth()
    {
        mouthAnimator.Play("OpenMouth");
    }

    public void CloseMouth()
    {
        mouthAnimator.Play("CloseMouth");
    }

    public void MouthOoh()
    {
        mouthAnimator.Play("MouthOoh");
    }
}
