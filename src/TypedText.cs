/*
 * Reveals text in a TextMesh one character at a time, with a random delay for each character.
 * TypeText queues the new characters and schedules the first. Update counts time until the delay
 * elapses, then FinishTypingNextLetter appends that character and schedules the next until the
 * queue ends.
 */
using UnityEngine;

public class TypedText : MonoBehaviour {
    public TextMesh textMesh;
	
	
	private float nextLetterTimer = 0.0f, nextLetterTime;
	
	public string currentText;
	public string targetText;
	
	public int queuedCharacterIndex = 0;
	public char[] queuedCharacters;
	
	public char nextLetter;
	public float minLetterTypeTime = 0.1f;
	public float maxLetterTypeTime = 0.15f;
	public float lineBreakTimeMultiplier = 2.0f;
	
	public bool finishedTyping;

    void Awake() {
        if (textMesh ==  null) {
			textMesh = gameObject.GetComponent<TextMesh>();
		}
    }
	

	void Update() {
		if (finishedTyping) {
			return;
		}
		
		if (nextLetterTimer < nextLetterTime) {
			nextLetterTimer += Time.deltaTime;
		
			if (nextLetterTimer >= nextLetterTime) {
				FinishTypingNextLetter();
			}
		}
	}
	
	public void ClearAllText() {
		queuedCharacters = new char[]{};
		// Zeroed timers together with finishedTyping leave Update idle until TypeText is called
		// again.
		nextLetterTimer = nextLetterTime = 0.0f;
		
		currentText = targetText = string.Empty;
		SetText(currentText);
		
		finishedTyping = true;
	}
	
	public void StartTypingNextLetter() {
		// nextLetter only decides the delay; FinishTypingNextLetter reads the queue again at the
		// same index.
		nextLetter = queuedCharacters[queuedCharacterIndex];
	
		nextLetterTimer = 0.0f;
		// With the defaults the delay lies between 0.1 and 0.15 seconds, and a line break doubles
		// it to between 0.2 and 0.3.
		nextLetterTime = Random.Range(minLetterTypeTime, maxLetterTypeTime);
		
		if (nextLetter == '\n') {
			nextLetterTime *= lineBreakTimeMultiplier;
		}
	}
	
	public void FinishTypingNextLetter() {
		currentText += queuedCharacters[queuedCharacterIndex];
		SetText(currentText);
			
		// After the last queued character, finishedTyping stops Update from scheduling more.
		if (queuedCharacterIndex >= queuedCharacters.Length-1) {
			finishedTyping = true;
		} else {
			queuedCharacterIndex++;
			StartTypingNextLetter();
		}
	}
	
	public void TypeText(string text) {
		// targetText accumulates across calls, while the queue holds only the new text and
		// restarts at index zero.
		targetText += text;
		
		queuedCharacters = text.ToCharArray();
		queuedCharacterIndex = 0;
		finishedTyping = false;
		StartTypingNextLetter();
	}
	
	public void InsertLineBreak() {

	}

	public void SetText(string text) {
        textMesh.text = text;
	}
	
}
