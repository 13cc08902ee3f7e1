using System.ComponentModel;
using System.Windows.Forms;

namespace MyForm
{ 
/// <summary>
/// Defines the Interface which must be implemented by all testitem class. 
/// </summary>
public interface IDbase
{
	string Name
	{
		get;
		set;
	}

	bool Dirty
	{
		get;
		set;
	}
}


public interface ISection
{
	bool HasQuestions();

	string Title
	{
		get;
		set;
	}

	string TitleRtf
	{
		get;
		set;
	}

	string Description
	{
		get;
		set;
	}

	void AddQuestion(Question quest);
}

}
