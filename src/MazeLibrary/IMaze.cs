/*
 * Declares what a maze type offers: binary load and save, sizing through Initialize, generation,
 * solving, cell lookup, player moves by key or coordinates, drawing and tracing, and a
 * MazeSolveComplete event, with the grid exposed as the jagged Cells array and the position as
 * CurrentCell.
 */
using System;
using System.Windows.Forms;

namespace MazeLibrary
{
	using	System.Drawing;
	using	System.Collections.Generic;
	using	System.IO;

	/// <summary>迷路</summary>
	public interface	IMaze
	{
		/// <summary>保存と読込</summary>
		void	Load(BinaryReader reader);
		void	Save(BinaryWriter writer);

		/// <summary>流れ初期化</summary>
		/// <param name="dimension">幅と高さ</param>
		void	Initialize(Size dimension);
		/// <summary>迷路生成</summary>
		void	Generate();

		/// <summary>解説</summary>
		void	Solve();
		/// <summary>迷路指定座標のセルを取出す</summary>
		Cell	GetCell(int x, int y);
		bool	Move(Keys key);
		bool	Move(int x, int y, List<Cell> trace);
		void	Draw(Graphics g);
		void	CellDraw(Cell cell, Graphics g);
		void	Trace(List<Cell> list, Graphics g);
		void	Reset();
		/// <summary>一筆書きをチェック</summary>
		void	GetChase(List<Cell> list);

		event EventHandler MazeSolveComplete;

		bool	Complete{get;set;}
		Cell	CurrentCell{get;set;}
		Cell[][]	Cells{get;set;}
	}
}
