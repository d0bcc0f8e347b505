/*
 * Plays queued player voice lines with subtitles. Play looks up a speech entry by its male clip's
 * name and appends it to a queue, starting Speech_Sequence if nothing is speaking. Speech_Sequence
 * shows the subtitle, plays the gender-specific clip, waits, and hides the view. FinishSpeaking
 * then either starts the next queued entry or clears the queue. NullPlayerSpeech only logs an
 * error when asked to play.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Prinelix.Language;
using Prinelix.UI;

namespace Prinelix
{
    public class NullPlayerSpeech : NullObject<NullPlayerSpeech>, IPlayerSpeech
    {
        public void Play(string name, int gender, bool underwater)
        {
            Debug.LogError("NullPlayerSpeech::Play:: Not implemented!");
            return;
        }
    }

    public class PlayerSpeech : ControllerBase, IPlayerSpeech
    {
        [SerializeField]
        UI.PlayerSpeechViewAdapterBase _view;
        [SerializeField]
        List<SpeechElement> _speech;

        [System.Serializable]
        class SpeechElement
        {
            public AudioClip Clip;
            public AudioClip ClipFemale;
            [LocalizationTermDropdown, LocalizationTermPreview]
            public string Subtitle;
        }

        bool _speaking;
        List<SpeechElement> _clips = new List<SpeechElement>();

        /// <summary>
        /// A missing view is replaced by the null adapter, so later Show, Hide and SubtitlesLabel
        /// calls still have an object to call.
        /// </summary>
        void Start()
        {
            if (_view == null)
            {
                Debug.LogError("PlayerSpeech:: No view component found!");
                _view = NullPlayerSpeechViewAdapter.Instance;
            }
        }

        /// <summary>
        /// A view of the wrong type also falls back to the null adapter.
        /// </summary>
        public override void SetView(ViewAdapterBase view)
        {
            _view = view as PlayerSpeechViewAdapterBase;
            if (_view == null)
            {
                Debug.LogError("PlayerSpeech:: No view component found!");
                _view = NullPlayerSpeechViewAdapter.Instance;
            }
        }

        public void Play(string name, int gender, bool underwater)
        {
            // Matches on Clip's asset name only; ClipFemale names are not searched, and an unknown
            // name is ignored.
            SpeechElement speech = _speech.Find(s => s.Clip != null && s.Clip.name == name);

            if (speech != null)
            {
                _clips.Add(speech);

                // Only one sequence runs at a time; while it is speaking, a new line waits in
                // _clips and is later played with the gender and underwater values of the call
                // that started the chain.
                if (!_speaking)
                {
                    StartCoroutine(Speech_Sequence(gender, underwater));
                }
            }
        }

        IEnumerator Speech_Sequence(int gender, bool underwater)
        {
            _speaking = true;

            // The front of the queue is played and stays in _clips until FinishSpeaking removes
            // it.
            SpeechElement speech = _clips[0];

            if (!string.IsNullOrEmpty(speech.Subtitle))
            {
                _view.SubtitlesLabel.Text = speech.Subtitle;
                _view.Show();
            }

            yield return new WaitForSeconds(0.1f);

            // Audio plays only when both clips are set and the player is not underwater; gender 0
            // picks Clip and any other value picks ClipFemale, while the subtitle shows either
            // way.
            if (speech.Clip && speech.ClipFemale && !underwater)
            {
                AudioManager.GetAudioPlayer().Play2D(gender == 0 ? speech.Clip : speech.ClipFemale, AudioMixerChannel.Voice, AudioPlayMode.Single);
            }

            // Each line takes a fixed 0.1 + 7 + 0.1 = 7.2 s, whatever the length of its clip.
            yield return new WaitForSeconds(7f);

            _view.Hide();

            yield return new WaitForSeconds(0.1f);

            FinishSpeaking(gender, underwater);
        }

        void FinishSpeaking(int gender, bool underwater)
        {
            // With more than one entry, the finished one is removed and the next one started; the
            // last entry is cleared and the speaking flag dropped, so a later Play starts a new
            // sequence.
            if (_clips.Count > 1)
            {
                _clips.RemoveAt(0);
                StartCoroutine(Speech_Sequence(gender, underwater));
            }
            else
            {
                _clips.Clear();
                _speaking = false;
            }
        }
    }
}
