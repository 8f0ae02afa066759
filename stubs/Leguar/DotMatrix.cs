// Replaces the outside dot-matrix display package (Leguar.DotMatrix) with a small working stand-in
// written from its callers: a board whose controller runs a queue of text and pause commands as
// frames pass. The current text is readable; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

namespace Leguar.DotMatrix
{
    public class DotMatrix : MonoBehaviour
    {
        private Controller controller;

        public Controller GetController() => controller ??= new Controller();

        private void Update() => GetController().Run(Time.deltaTime);
    }

    public abstract class Command
    {
    }

    public class TextCommand : Command
    {
        public readonly string text;

        public TextCommand(string text) => this.text = text;
    }

    public class PauseCommand : Command
    {
        public readonly float seconds;

        public PauseCommand(float seconds) => this.seconds = seconds;
    }

    /// <summary>
    /// A text command puts its text on the board at once; a pause holds the rest of the queue for
    /// its seconds.
    /// </summary>
    public class Controller
    {
        private readonly Queue<Command> queue = new Queue<Command>();
        private float paused;

        public float DefaultSpeedDotsPerSecond;

        public string text { get; private set; } = string.Empty;

        /// <summary>
        /// True once every queued command has run and the last pause is over.
        /// </summary>
        public bool IsIdle => queue.Count == 0 && paused <= 0f;

        public void AddCommand(Command command) => queue.Enqueue(command);

        /// <summary>
        /// Drops the queued commands and ends a running pause; the text on the board stays.
        /// </summary>
        public void ClearCommands()
        {
            queue.Clear();
            paused = 0f;
        }

        internal void Run(float deltaTime)
        {
            paused -= deltaTime;
            while (paused <= 0f && queue.Count > 0)
            {
                Command command = queue.Dequeue();
                if (command is TextCommand textCommand) text = textCommand.text;
                if (command is PauseCommand pause) paused = pause.seconds;
            }
        }
    }
}
